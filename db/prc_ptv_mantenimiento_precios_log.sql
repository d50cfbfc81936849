-- prc_ptv_mantenimiento_precios_log (clsPreciosLog): consulta del registro de cambios de PVP (ptv_precios_log).
-- Sentencias: SELECT_FILTRO_PRODUCTO (unidades de venta cuyo producto coincide por codigo o descripcion con varValor).
-- Sentencia elegida para el metodo que la recibe:
--   funSelectReporte: SELECT_REPORTE (cambios de PVP de la unidad intProductoUnidad, 0 todas, entre las fechas
--   varDesde y varHasta, ambas incluidas, en texto aaaa-mm-dd o dd/mm/aaaa).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_precios_log(
    IN varSentencia VARCHAR(50),
    IN varValor VARCHAR(300),
    IN varDesde VARCHAR(30),
    IN varHasta VARCHAR(30),
    IN intProductoUnidad INT)
BEGIN
    DECLARE datDesde DATE DEFAULT STR_TO_DATE(LEFT(varDesde, 10), IF(varDesde LIKE '%/%', '%d/%m/%Y', '%Y-%m-%d'));
    DECLARE datHasta DATE DEFAULT STR_TO_DATE(LEFT(varHasta, 10), IF(varHasta LIKE '%/%', '%d/%m/%Y', '%Y-%m-%d'));
    CASE varSentencia
    WHEN 'SELECT_FILTRO_PRODUCTO' THEN
        SELECT PRU_ID, PRD_CODIGO, PRD_DESCRIPCION, UDM_DESCRIPCION, PRU_TIPO_UNIDAD, PPC_PVP FROM vw_det_producto
        WHERE CONCAT(IFNULL(PRD_CODIGO, ''), ' ', IFNULL(PRD_DESCRIPCION, '')) LIKE CONCAT('%', IFNULL(varValor, ''), '%')
        ORDER BY PRD_DESCRIPCION, PRU_FACTOR;
    WHEN 'SELECT_REPORTE' THEN
        SELECT l.PLG_FECHA, v.PRU_ID, v.PRD_CODIGO, v.PRD_DESCRIPCION, v.UDM_DESCRIPCION, v.PRU_TIPO_UNIDAD,
               l.PLG_PVP_ANTERIOR, l.PLG_PVP_NUEVO, l.PLG_USUARIO
        FROM ptv_precios_log l JOIN vw_det_producto v ON v.PRU_ID = l.PRU_ID
        WHERE (IFNULL(intProductoUnidad, 0) = 0 OR l.PRU_ID = intProductoUnidad)
          AND l.PLG_FECHA >= datDesde AND l.PLG_FECHA < DATE_ADD(datHasta, INTERVAL 1 DAY)
        ORDER BY l.PLG_FECHA, l.PLG_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_precios_log', varSentencia);
    END CASE;
END //
DELIMITER ;
