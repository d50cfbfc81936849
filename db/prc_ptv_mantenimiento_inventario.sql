-- prc_ptv_mantenimiento_inventario (clsInventario): existencias de cada unidad de venta por bodega (INV_) y por lote (DEI_).
-- Filtros: texto vacio o id 0 no filtra; intMinMax 1 (o no enviado) deja todas las unidades y otro valor solo las que
-- estan bajo su existencia minima (funSelectPorParamLote lo llama intTodos).
-- Consultas, una fila por registro de existencias (unidad y bodega): SELECT_PRODUCTO, SELECT_POR_BARRAS, SELECT_POR_CODIGO,
-- SELECT_INVENTARIO. Una fila por lote (INV_EXISTENCIA_ACTUAL es la cantidad del lote):
-- SELECT_INVENTARIO_LOTE, SELECT_INVENTARIO_LOTESAP (el codigo SAP, PRD_CODIGO, igual a varCodigo) y las de reportes.
-- Sentencias elegidas para los metodos que reciben la sentencia:
--   funSelectPorSentencia: SELECT_PRODUCTO, SELECT_POR_BARRAS, SELECT_POR_CODIGO o SELECT_INVENTARIO.
--   funSelectPorSentenciaAll y funSelectPorParamLoteDTProd: SELECT_INVENTARIO_LOTE o SELECT_INVENTARIO_LOTESAP.
--   funSelectExistenciasValorizadas (las tres): SELECT_EXISTENCIAS_VALORIZADAS, existencias por lote con su costo; varLote
--     trae el codigo SAP y intMinima, intMaxima, intActual los indicadores IVA, ICE y CONSEP (cuando llegan, filtran).
--   funSelectRotacion, funSelectRotacionLote y funSelectRotacionRep: SELECT_ROTACION, los lotes (varLote) con ventas entre
--     datFechaElabora y datFechaCaduca, con las unidades vendidas en VEN_CANTIDAD.
--   funUpdateBonificacionConsignacion: UPDATE_BONIFICACION_CONSIGNACION.
-- Movimientos (intID es el PRU_ID; varCodigo el lote). Cada parametro se lee por lo que su llamador pone en el:
--   INSERT: registro de la unidad en la bodega intEstado (INV_ESTADO); devuelve el INV_ID nuevo.
--   UPDATE_INVENTARIO: existencia actual y reservada del registro intEstado (INV_ID).
--   UPDATE_INVENTARIO_LOTE: el lote varLote del registro intEstado (INV_ID) queda con intActual unidades (el registro
--     cambia en la misma diferencia) y reservada intReservada; lo modifica varCodigo (INV_USUARIO_MODIFICA).
--   UPDATE_INVENTARIO_LOTE_PROD: lo mismo para el registro intTprID (INV_ID), con la caducidad del lote y la maxima.
--   UPDATE_TRANSFERENCIA / UPDATE_TRANSFERENCIAN: intActual unidades salen de / entran al lote en la bodega varCategoria.
--   UPDATE_TRANSFERENCIA_BODEGA: salen de la bodega varCategoria y entran a la bodega intIdBodega (INV_ESTADO).
--   UPDATE_COMPRA: entran al lote en la bodega intIdBodega; lote nuevo con sus fechas, costo, PVF y margen, registro nuevo
--     con intMinima e intMaxima.
--   UPDATE_DEVOLUCION: salen del lote en la bodega intIdBodega y quedan como devolucion (ptv_transferencia, estado 3) al
--     proveedor intProID con la factura de compra varCategoria y el motivo varDescripcion; devuelve su TRI_ID.
--   UPDATE_BONIFICACION_CONSIGNACION: unidades bonificadas o en consignacion (varTipoUnidad) entran al lote en la bodega
--     varCategoria, con sus fechas, costo, PVF y margen si el lote es nuevo.
--   Los demas devuelven el INV_ID movido (el de destino cuando entran).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_inventario(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN varCodigo VARCHAR(300),
    IN varCodigoBarras VARCHAR(50),
    IN intTprID INT,
    IN varDescripcion VARCHAR(300),
    IN intMarID INT,
    IN varCategoria VARCHAR(200),
    IN varTipoUnidad VARCHAR(50),
    IN intIdBodega INT,
    IN intMinMax INT,
    IN varLote VARCHAR(50),
    IN intMinima INT,
    IN intMaxima INT,
    IN intActual INT,
    IN intReservada INT,
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50),
    IN datFechaElabora DATETIME,
    IN datFechaCaduca DATETIME,
    IN decCosto DECIMAL(18,4),
    IN decPVF DECIMAL(18,4),
    IN decMargen DECIMAL(18,4),
    IN intSinID INT,
    IN intProID INT,
    IN decPVP DECIMAL(18,4))
BEGIN
    DECLARE intInvID INT;
    DECLARE intPruID INT;
    DECLARE intBogID INT;
    DECLARE intLote INT;
    CASE
    WHEN varSentencia IN ('SELECT_PRODUCTO', 'SELECT_POR_BARRAS', 'SELECT_POR_CODIGO', 'SELECT_INVENTARIO', 'SELECT_INVENTARIO_LOTE',
                          'SELECT_INVENTARIO_LOTESAP', 'SELECT_EXISTENCIAS_VALORIZADAS', 'SELECT_ROTACION') THEN
        SELECT v.PRU_ID, v.PRD_ID, v.PRD_CODIGO, v.PRD_DESCRIPCION, v.UDM_ID, v.UDM_DESCRIPCION, v.PRU_TIPO_UNIDAD, v.PRU_FACTOR,
               v.PRU_ESTADO, v.INV_ID, v.INV_EMP_ID, v.BOG_ID, v.INV_EXISTENCIA_MINIMA, v.INV_EXISTENCIA_MAXIMA,
               COALESCE(d.DEI_CANTIDAD, v.INV_EXISTENCIA_ACTUAL) AS INV_EXISTENCIA_ACTUAL, v.INV_EXISTENCIA_RESERVADA, v.INV_ESTADO,
               v.INV_USUARIO_CREA, v.INV_FECHA_CREA, v.INV_USUARIO_MODIFICA, v.INV_FECHA_MODIFICA, d.DEI_ID, d.DEI_LOTE,
               d.DEI_FECHA_ELABORACION, d.DEI_FECHA_CADUCIDAD, d.DEI_COSTO, d.DEI_PVF, d.DEI_MARGEN, d.DEI_CANTIDAD,
               v.PRD_TIPO_PERCHA, v.PRD_TIPO_BANDEJA,
               (SELECT SUM(s.VEN_CANTIDAD) FROM ptv_venta s
                WHERE s.PRU_ID = v.PRU_ID AND s.BOG_ID <=> v.BOG_ID AND s.VEN_LOTE <=> d.DEI_LOTE
                  AND DATE(s.VEN_FECHA) BETWEEN DATE(datFechaElabora) AND DATE(datFechaCaduca)) AS VEN_CANTIDAD
        FROM vw_inventario v
        LEFT JOIN ptv_det_inventario d ON d.INV_ID = v.INV_ID
            AND varSentencia NOT IN ('SELECT_PRODUCTO', 'SELECT_POR_BARRAS', 'SELECT_POR_CODIGO', 'SELECT_INVENTARIO')
        WHERE v.INV_EMP_ID = intEmpID
          AND IFNULL(v.PRD_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
          AND IFNULL(v.PRD_CODIGO_BARRAS, '') LIKE CONCAT('%', IFNULL(varCodigoBarras, ''), '%')
          AND (varSentencia <> 'SELECT_INVENTARIO_LOTESAP' OR IFNULL(varCodigo, '') = '' OR v.PRD_CODIGO = varCodigo)
          AND (varSentencia <> 'SELECT_EXISTENCIAS_VALORIZADAS' OR IFNULL(varLote, '') = '' OR v.PRD_CODIGO = varLote)
          AND (varSentencia <> 'SELECT_ROTACION' OR IFNULL(d.DEI_LOTE, '') LIKE CONCAT('%', IFNULL(varLote, ''), '%'))
          AND (IFNULL(intTprID, 0) = 0 OR v.TPR_ID = intTprID)
          AND IFNULL(v.PRD_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
          AND (IFNULL(intMarID, 0) = 0 OR v.MAR_ID = intMarID)
          AND IFNULL(v.CAT_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varCategoria, ''), '%')
          AND IFNULL(v.PRU_TIPO_UNIDAD, '') LIKE CONCAT('%', IFNULL(varTipoUnidad, ''), '%')
          AND (IFNULL(intIdBodega, 0) = 0 OR v.BOG_ID = intIdBodega)
          AND (IFNULL(intMinMax, 1) = 1 OR v.INV_EXISTENCIA_ACTUAL < v.INV_EXISTENCIA_MINIMA)
          AND (intMinima IS NULL OR v.PRD_IVA = intMinima)
          AND (intMaxima IS NULL OR v.PRD_ICE = intMaxima)
          AND (intActual IS NULL OR v.PRD_CONSEP = intActual)
        HAVING varSentencia <> 'SELECT_ROTACION' OR VEN_CANTIDAD > 0
        ORDER BY PRD_DESCRIPCION, PRU_FACTOR, BOG_ID, DEI_LOTE;
    WHEN varSentencia = 'INSERT' THEN
        INSERT INTO ptv_inventario (INV_EMP_ID, PRU_ID, BOG_ID, INV_EXISTENCIA_MINIMA, INV_EXISTENCIA_MAXIMA, INV_EXISTENCIA_ACTUAL,
            INV_EXISTENCIA_RESERVADA, INV_ESTADO, INV_USUARIO_CREA, INV_FECHA_CREA)
        VALUES (intEmpID, intID, intEstado, intMinima, intMaxima, intActual, intReservada, 1, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS INV_ID;
    WHEN varSentencia = 'UPDATE_INVENTARIO' THEN
        UPDATE ptv_inventario
        SET INV_EXISTENCIA_ACTUAL = intActual, INV_EXISTENCIA_RESERVADA = intReservada, INV_USUARIO_MODIFICA = varUsuarioCrea,
            INV_FECHA_MODIFICA = NOW()
        WHERE INV_ID = intEstado AND INV_EMP_ID = intEmpID;
        SELECT intEstado AS INV_ID;
    WHEN varSentencia IN ('UPDATE_INVENTARIO_LOTE', 'UPDATE_INVENTARIO_LOTE_PROD') THEN
        SET intInvID = IF(varSentencia = 'UPDATE_INVENTARIO_LOTE', intEstado, intTprID);
        SELECT i.PRU_ID, i.BOG_ID, IFNULL(d.DEI_CANTIDAD, 0) INTO intPruID, intBogID, intLote
        FROM ptv_inventario i LEFT JOIN ptv_det_inventario d ON d.INV_ID = i.INV_ID AND d.DEI_LOTE = varLote
        WHERE i.INV_ID = intInvID AND i.INV_EMP_ID = intEmpID;
        CALL prc_ptv_mover_lote(intEmpID, intPruID, intBogID, varLote, intActual - intLote,
            IF(varSentencia = 'UPDATE_INVENTARIO_LOTE', varCodigo, varUsuarioCrea), NULL, datFechaCaduca, NULL, NULL, NULL, 0, 0, intInvID);
        UPDATE ptv_det_inventario SET DEI_FECHA_CADUCIDAD = IFNULL(datFechaCaduca, DEI_FECHA_CADUCIDAD)
        WHERE INV_ID = intInvID AND DEI_LOTE = varLote;
        UPDATE ptv_inventario
        SET INV_EXISTENCIA_RESERVADA = IFNULL(intReservada, INV_EXISTENCIA_RESERVADA), INV_EXISTENCIA_MAXIMA = IFNULL(intMaxima, INV_EXISTENCIA_MAXIMA)
        WHERE INV_ID = intInvID;
        SELECT intInvID AS INV_ID;
    WHEN varSentencia IN ('UPDATE_TRANSFERENCIA', 'UPDATE_TRANSFERENCIAN', 'UPDATE_TRANSFERENCIA_BODEGA') THEN
        IF varSentencia <> 'UPDATE_TRANSFERENCIAN' THEN
            CALL prc_ptv_mover_lote(intEmpID, intID, varCategoria, varCodigo, -intActual, varUsuarioCrea, NULL, NULL, NULL, NULL, NULL, 0, 0, intInvID);
        END IF;
        IF varSentencia <> 'UPDATE_TRANSFERENCIA' THEN
            CALL prc_ptv_mover_lote(intEmpID, intID, IF(varSentencia = 'UPDATE_TRANSFERENCIAN', varCategoria, intIdBodega), varCodigo,
                intActual, varUsuarioCrea, NULL, NULL, NULL, NULL, NULL, 0, 0, intInvID);
        END IF;
        SELECT intInvID AS INV_ID;
    WHEN varSentencia IN ('UPDATE_COMPRA', 'UPDATE_BONIFICACION_CONSIGNACION') THEN
        CALL prc_ptv_mover_lote(intEmpID, intID, IF(varSentencia = 'UPDATE_COMPRA', intIdBodega, varCategoria), varCodigo, intActual,
            varUsuarioCrea, datFechaElabora, datFechaCaduca, decCosto, decPVF, decMargen, intMinima, intMaxima, intInvID);
        SELECT intInvID AS INV_ID;
    WHEN varSentencia = 'UPDATE_DEVOLUCION' THEN
        CALL prc_ptv_mover_lote(intEmpID, intID, intIdBodega, varCodigo, -intActual, varUsuarioCrea, NULL, NULL, NULL, NULL, NULL, 0, 0, intInvID);
        INSERT INTO ptv_transferencia (TRI_EMP_ID, TRI_PRU_ID, TRI_LOTE, TRI_FECHA_ELABORACION, TRI_FECHA_CADUCIDAD, TRI_CANTIDAD,
            TRI_CANTIDAD_RECIBIDA, TRI_COSTO, TRI_PVF, TRI_MARGEN, TRI_ESTADO_TRANSFERENCIA, TRI_ID_ORIGEN, TRI_ID_DESTINO, TRI_SEC_TRANSF,
            TRI_OBSERVACION, TRI_USUARIO_CREA, TRI_FECHA_CREA)
        VALUES (intEmpID, intID, varCodigo, datFechaElabora, datFechaCaduca, intActual, intActual, decCosto, decPVF, decMargen, 3,
            intIdBodega, intProID, varCategoria, varDescripcion, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS TRI_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_inventario', varSentencia);
    END CASE;
END //
DELIMITER ;
